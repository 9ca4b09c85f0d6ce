/*
 * Collects the jobs that have certified time entries in a seven-day window ending at a given date,
 * builds one CJIMap per job from its actrec row, and parses tab-delimited weekly lines into EJWMap
 * records in a federal or a state layout. GetCertifiedJobsWithEmployees returns a SortedDictionary
 * keyed by job number, with each job's distinct employee numbers as the value. It can add
 * certified active jobs that have no work, with an empty value. CreateCJIRecord checks a
 * dictionary of that same type, plus a shared reassignedJobNumbers map it appends to, when it
 * picks a replacement for a job number too large for an int.
 */
using System;
using System.Linq;

using ZalriRix.DataAccess;
using ZalriRix.IxteDex;
using s100 = NorveTor.SQL;

using ZalriRix.IxteDex.Assemblers;

using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

using System.Collections.Generic;
using eEJW = ZalriRix.IxteDex.eEJW;

namespace ZalriRix.ZenteRio
{
	public partial class QueryManager
	{
		#region ***** Creators *****
		// create a CJIMap
		private CJIMap CreateCJIRecord( s100.Connection connection, decimal jobNumber, SortedDictionary<decimal, string> certifiedJobsWithEmployees ,ref Dictionary<decimal, int> reassignedJobNumbers, string endDate)
		{
			// we need to create the map and fill it.
			CJIMap cJIMap = new CJIMap();
			// define what is in the CJI record
			string queryFields = "actrec.jobnme,actrec.connum,actrec.cntrct,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde";
			// The order of these fields fixes the data indices used below, so inserting or
			// reordering a field shifts every data[n] read after the split.
			queryFields += ",actrec.county,actrec.fednum,actrec.stenum,actrec.awddte,actrec.strdte,actrec.dtecmp,actrec.pctcmp,actrec.typwrk,actrec.subcnt,";
			queryFields += "actrec.prmnme,actrec.prmadd,actrec.prmcty,actrec.prmste,actrec.prmzip,actrec.prmphn,actrec.prmeml,";
			queryFields += "actrec.awdcnt,actrec.awdfnm,actrec.awdlnm,actrec.awdadd,actrec.awdcty,actrec.awdste,actrec.awdzip,actrec.awdphn,actrec.awdeml,actrec.sttdte";
			// Reads the listed columns of the actrec row whose recnum equals the job number as one
			// tab-separated string, so data[0] is jobnme, data[16] is subcnt and data[33] is
			// sttdte.
			string jobData = MiddleMan.GetField(connection, "actrec", queryFields, jobNumber.ToString(), "recnum");
			string[] data = jobData.Split(char.Parse("\t"));
			// job numbers beyond the integer range get a unique replacement number.
			string jobName = data[0];
			// A job number above Int32.MaxValue gets a replacement. The leading "1" and a run of
			// the digit replacementInt overwrite its first digits, and the candidate is retried
			// until it is not a key of either dictionary.
			if (jobNumber > Int32.MaxValue)
			{
				decimal newJobNumber = jobNumber;
				int decimalPosition = 0;
				int replacementInt = 1;
				do
				{
					// Each digit gets five positions, then the candidate restarts from the
					// original number with the next digit. Past digit 9 the method returns a map
					// with no data set.
					if (decimalPosition >= 5)
					{
						newJobNumber = jobNumber;
						decimalPosition = 0;
						replacementInt++;
						if (replacementInt > 9)
						{
							return cJIMap;
						}
					}
					decimalPosition++;
					// Example: 3000000000 gives 1000000000 at position 1. If that collides,
					// position 2 gives "1" + "1" + "00000000" = 1100000000. The substring comes
					// from the previous candidate, so candidates build on each other.
					newJobNumber = MBString.Str_Num_Val("1" + (new string(char.Parse(replacementInt.ToString()), decimalPosition - 1)) + newJobNumber.ToString().Substring(decimalPosition));
				} while (certifiedJobsWithEmployees.ContainsKey(newJobNumber) || reassignedJobNumbers.ContainsKey(newJobNumber));
				// The candidate keeps the original's digit count and starts with 1. A ten-digit
				// job number therefore maps to at most 1999999999, which fits in an int. Storing
				// the pair in the shared dictionary lets later calls see it.
				reassignedJobNumbers.Add(jobNumber, Decimal.ToInt32(newJobNumber));
				jobNumber = newJobNumber;
				// The leading "*" marks a project name whose job id was replaced.
				jobName = "*" + jobName;
			}
			cJIMap.SetData(eCJI.JobId, jobNumber.ToString());
			cJIMap.SetData(eCJI.ProjectName, jobName);
			cJIMap.SetData(eCJI.ProjectNumber, data[1]);
			// A subcnt value of 1 selects contractor type "S", and any other value selects "C".
			bool isPublicJob = MBString.Str_Num_Val(data[16]) == 1;
			if (isPublicJob)
			{
				cJIMap.SetData(eCJI.ContractorType, "S");
			}
			else
			{
				cJIMap.SetData(eCJI.ContractorType, "C");
			}
			// The two address lines are joined with a space only when the second line is
			// non-empty, so a one-line address gets no trailing space.
			string jobLocationStreetAddress2 = data[3];
			if (data[4].Length > 0)
			{
				jobLocationStreetAddress2 = jobLocationStreetAddress2 + " " + data[4];
			}
			cJIMap.SetData(eCJI.ProjectAddress, jobLocationStreetAddress2);
			cJIMap.SetData(eCJI.ContractAmount, FormatDecimalValue(data[2]));
			// The license number is read from cmpany with no key value, so every job gets the same
			// license.
			string projectLicense = MiddleMan.GetField(connection, "cmpany", "cmpany.licnum", "", "");
			cJIMap.SetData(eCJI.LicenseNumber, projectLicense);
			// The awarding contractor block uses indices 24 to 32, and index 33 holds the start
			// date.
			cJIMap.SetData(eCJI.AwardingContractor, data[24]);
			cJIMap.SetData(eCJI.AC_FirstName, data[25]);
			cJIMap.SetData(eCJI.AC_LastName, data[26]);
			cJIMap.SetData(eCJI.AC_Address, data[27]);
			cJIMap.SetData(eCJI.AC_City, data[28]);
			cJIMap.SetData(eCJI.AC_State, data[29]);
			cJIMap.SetData(eCJI.AC_ZipCode, data[30]);
			cJIMap.SetData(eCJI.AC_PhoneNumber, data[31]);
			cJIMap.SetData(eCJI.AC_Email, data[32]);
			cJIMap.SetData(eCJI.ProjectStartDate, data[33]);
			cJIMap.SetData(eCJI.AwardDate, data[11]);
			cJIMap.SetData(eCJI.County, data[8]);
			cJIMap.SetData(eCJI.FederalProjectNumber, data[9]);
			cJIMap.SetData(eCJI.StateProjectNumber, data[10]);
			cJIMap.SetData(eCJI.EstimatedCompletionDate, data[13]);
			cJIMap.SetData(eCJI.EstimatedPercentComplete, data[14]);
			cJIMap.SetData(eCJI.TypeOfWork, data[15]);
			cJIMap.SetData(eCJI.PrimeContractor, data[17]);
			cJIMap.SetData(eCJI.PC_Address, data[18]);
			cJIMap.SetData(eCJI.PC_City, data[19]);
			cJIMap.SetData(eCJI.PC_State, data[20]);
			cJIMap.SetData(eCJI.PC_ZipCode, data[21]);
			cJIMap.SetData(eCJI.PC_PhoneNumber, data[22]);
			cJIMap.SetData(eCJI.PC_EmailAddress, data[23]);
			cJIMap.SetData(eCJI.ProjectCity, data[5]);
			cJIMap.SetData(eCJI.ProjectState, data[6]);
			cJIMap.SetData(eCJI.ProjectZipCode, data[7]);
			// PayrollNumber is set only when the start date (strdte) is present and its day number
			// is on or before the end date's. Otherwise the field stays unset.
			if (data[12].Length > 0)
			{
				int subawardedDate = MBDate.Date2Num(data[12]);
				int marvinEndDate = MBDate.Date2Num(endDate);
				if (subawardedDate <= marvinEndDate)
				{
					cJIMap.SetData(eCJI.PayrollNumber, MBDate.NumberOfWeeks(data[12], endDate).ToString());
				}
			}
			return cJIMap;
		}

		// create an EJWMap
		private EJWMap CreateEJWFederalRecord(string ejwData)
		{
			// we need to create the map and fill it.
			EJWMap ejwMap = new EJWMap();

			// Job Level information
			ejwMap.SetData(eEJW.JobId, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Str_Nxt_Stx returns the leading field up to the tab and strips it from ejwData
			// through ref, so each call reads the next field. The order of these calls must match
			// the order of fields in the input line. The ref only changes this method's copy of
			// the string, not the caller's.
			ejwMap.SetData(eEJW.WeekEndDate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.WorkClassification, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.JobGross, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalGross, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FWH, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SWH, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SUI, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SDI, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Other, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Net, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Employee Level information
			ejwMap.SetData(eEJW.RegularHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CashFringeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Regular hours occupy seven consecutive slots, 1 through 7, in input order.
			ejwMap.SetData(eEJW.RegularHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

			ejwMap.SetData(eEJW.OvertimeHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

			// The federal layout ends with these five fields, 33 fields in all. Anything after the
			// 33rd field is left unread.
			ejwMap.SetData(eEJW.SS, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Medicare, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.ClassLevel, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.ClassPercent, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CashFringeOvertimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			return ejwMap;
		}

		// create an EJWMap
		private EJWMap CreateEJWStateRecord(string ejwData)
		{
			// we need to create the map and fill it.
			EJWMap ejwMap = new EJWMap();

			// Job Level information
			ejwMap.SetData(eEJW.JobId, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// The state layout matches the federal one through the seventh overtime hours field
			// (28 fields), then diverges.
			ejwMap.SetData(eEJW.WeekEndDate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.WorkClassification, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.JobGross, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalGross, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FWH, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SWH, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SUI, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SDI, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Other, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Net, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Employee Level information
			ejwMap.SetData(eEJW.RegularHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CashFringeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.RegularHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

			ejwMap.SetData(eEJW.OvertimeHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.OvertimeHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

			// Double-time rate and hours come before SS here, so SS, Medicare and the class fields
			// sit eight positions later than in the federal layout.
			ejwMap.SetData(eEJW.DoubleTimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.DoubleTimeHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.SS, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.Medicare, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.ClassLevel, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.ClassPercent, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CashFringeOvertimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CashFringeDoubleTimeHourlyRate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Seven fringe benefit hour slots follow the two cash fringe rates.
			ejwMap.SetData(eEJW.FringeBenefitHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.FringeBenefitHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Check number, classification code, total hours, non-prevailing flag and check date
			// come next, in that order.
			ejwMap.SetData(eEJW.CheckNumber, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.WorkClassificationCode, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.NonPrevailing, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.CheckDate, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			// Per-day total hours follow, and union dues is the last field, 62 fields in all.
			ejwMap.SetData(eEJW.TotalHours1, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours2, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours3, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours4, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours5, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours6, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.TotalHours7, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			ejwMap.SetData(eEJW.UnionDues, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
			return ejwMap;
		}
		#endregion

		#region ***** Utitiles ******
		// get list of jobs with at least one certified employee, create list of employees.
		private SortedDictionary<decimal, string> GetCertifiedJobsWithEmployees(s100.Connection connection, string endDate, out int totalEmployeesReported)
		{
			
			// Keys are job numbers kept in ascending order. Each value lists the job's distinct
			// employee numbers, each followed by a tab.
			SortedDictionary<decimal, string> certifiedJobsWithEmployees = new SortedDictionary<decimal, string>();
			// This list holds the distinct employees of the job currently being grouped and is
			// cleared after each job.
			List<decimal> uniqueEmployeesNumbers = new List<decimal>();
			totalEmployeesReported = 0;

			string[] jobData = new string[3];
			

			String empfld = string.Empty;

			// set the start date to 6 days before the end date
			int intEndDate = MBDate.Date2Num(endDate);
			// Round-tripping endDate through a day number gives the end date in the format
			// MBDate.Num2Date produces for the query.
			string queryEndDate = MBDate.Num2Date(intEndDate);
			// Subtracting 6 gives a seven-day window including both ends: an end date with day
			// number 700 makes the start day number 694.
			intEndDate -= 6;
			string startDate = MBDate.Num2Date(intEndDate);
			
			// The uppercased crtfid column is compared with the literal 'Y ', including its
			// trailing space.
			string certfiedCondition = " And UCase$(tmcdln.crtfid) = 'Y '";
			
			empfld = "tmcdln.jobnum,payrec.empnum";
			//this query returns jobnumbers first and then any employee number tied to the job number.
			string query = "Select " + empfld + " From tmcdln,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
			// Only payroll records with status 2 or 3, a positive job number and positive hours
			// worked are included.
			query += " Where (payrec.status = 2 or payrec.status = 3) " + certfiedCondition + " And tmcdln.jobnum > 0 And tmcdln.hrswrk > 0";
			// The ORDER BY on jobnum is what the grouping loop below depends on. Dates are written
			// as #-delimited literals.
			query += " And payrec.strprd >= #" + startDate + "# And payrec.payprd <= #" + queryEndDate + "# Order By tmcdln.jobnum, payrec.empnum";

			

			RowData jobEmployees = connection.ReadData(query);
			List<String> jobDataStrings = jobEmployees.GetFieldData();
			int i = 0;
			while (i < jobDataStrings.Count())
			{
				// In the converted row, the job number is at index 1 and the employee number at
				// index 2.
				jobData = MBString.ConvertToStringArray(jobDataStrings[i]);
				decimal currentJobNumber = MBString.Str_Num_Val(jobData[1]);
				// Starting nextJobNumber equal to currentJobNumber makes the inner loop process
				// the current row at least once.
				decimal nextJobNumber = currentJobNumber; // makes us start at least once.
				// Consumes one run of consecutive rows with the same job number. If rows were not
				// sorted, a job could form two runs, and the Add below would throw on the
				// duplicate key.
				while ((i < jobDataStrings.Count()) && (nextJobNumber == currentJobNumber))
				{
					decimal currentEmployee = MBString.Str_Num_Val(jobData[2]);
					if (!uniqueEmployeesNumbers.Contains(currentEmployee))
					{
						uniqueEmployeesNumbers.Add(currentEmployee);
					}
					i++;
					if (i < jobDataStrings.Count())
					{
						jobData = MBString.ConvertToStringArray(jobDataStrings[i]);
						nextJobNumber = MBString.Str_Num_Val(jobData[1]);
					}
					else
					{
						// -1 can never equal a job number, because the query requires jobnum > 0,
						// so the inner loop ends.
						nextJobNumber = -1;//exit while.
					}
					
				}
				string values = string.Empty;
				foreach (decimal num in uniqueEmployeesNumbers)
				{
					// Example: employees 101 and 205 on a job give the value "101\t205\t". Each
					// job from the query has at least one row, so its value is never empty.
					values += num.ToString() + "\t";
				}
				certifiedJobsWithEmployees.Add(currentJobNumber, values);
				// The total counts distinct employees per job, so an employee on two jobs is
				// counted twice.
				totalEmployeesReported += uniqueEmployeesNumbers.Count();
				uniqueEmployeesNumbers.Clear();
			}
			// When all certified jobs are requested, certified active jobs with no work in the
			// window are added with empty values. They do not change totalEmployeesReported.
			if (HasRequestedAllCertifiedJobs)
			{
				AddCurrentCertifiedJobsWithNoWOrk(connection, ref certifiedJobsWithEmployees);
			}
			return certifiedJobsWithEmployees;
		}
		private void AddCurrentCertifiedJobsWithNoWOrk(s100.Connection connection, ref SortedDictionary<decimal, string> certifiedJobEmployees)
		{
			// Selects actrec records whose status maps to a jobsts row with sysjob 3 or 4 and
			// whose crtfid is the number 1.
			string query = "Select actrec.recnum From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where (jobsts.sysjob = 3 or jobsts.sysjob = 4) and actrec.crtfid = 1";
			RowData jobEmployees = connection.ReadData(query);
			List<String> jobDataStrings = jobEmployees.GetFieldData();
			foreach (var data in jobDataStrings)
			{
				String[] curInfo = MBString.ConvertToStringArray(data);
				// The record number is read from index 1 of the converted row, as in the grouping
				// loop above.
				decimal curRecNum = MBString.Str_Num_Val(curInfo[1]);
				// Jobs already present keep their employee list. New jobs get String.Empty, which
				// tells them apart from jobs with reported work, since those always have at least
				// one employee.
				if (!(certifiedJobEmployees.ContainsKey(curRecNum)))
				{
					certifiedJobEmployees.Add(curRecNum, String.Empty);
				}
			}
		}
		#endregion
	}
}
