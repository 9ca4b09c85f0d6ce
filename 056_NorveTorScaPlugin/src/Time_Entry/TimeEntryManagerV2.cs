/*
 * Posts a batch of TimeEntryV2 records to the payroll API as daily payroll lines and reports each
 * record as accepted or rejected. PostTimeEntry runs a fixed pipeline. CreateDailyPayrollLines
 * converts the records to lines. PreValidateDailyPayrollLines drops lines whose hours are missing
 * or whose employee, job, phase, cost code or pay group is not found in the data files.
 * PopulateMissingLineData looks up the remaining payroll fields, and GetApiDailyPayrollAddResponse
 * sends the lines one at a time. Records rejected during validation and records rejected by the
 * API go into the same rejected list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Shared;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Time_Entry
{
	internal class TimeEntryManagerV2
	{

		public static PostEntryResponse<TimeEntryV2> PostTimeEntry(string userName, System.Security.SecureString password, string dataPath, IEnumerable<TimeEntryV2> timeEntries)
		{
			var acceptedTimeEntries = new List<TimeEntryV2>();
			var rejectedTimeEntries = new List<EntityErrorInformation<TimeEntryV2>>();

			// Must come first, because validation reads the path back through
			// DataFunctions.GetDataPath for every record-existence lookup.
			DataFunctions.SetDataPath(dataPath);

			var dailyPayrollLines = CreateDailyPayrollLines(timeEntries);
			// Keeps only the lines that pass, so rejected records are never filled in or posted;
			// their errors are appended to rejectedTimeEntries.
			dailyPayrollLines = PreValidateDailyPayrollLines(dailyPayrollLines, ref rejectedTimeEntries);
			PopulateMissingLineData(ref dailyPayrollLines);

			// The drive is the first character of dataPath, so a path starting "C:" gives "C". An
			// empty dataPath makes Substring throw.
			var drive = dataPath.Substring(0, 1);
			var company = MBString.GetCompanyNameFromPath(dataPath);

			ApiManager.DisableRequests();
			ApiManager.SetDataDrive(drive);
			ApiManager.EnableRequests();

			var errorInformation = new List<string>();
			foreach (var dailyPayrollLine in dailyPayrollLines)
			{

				string responseStatus;
				// The password is turned into plain text for each call. The status text that comes
				// back through responseStatus is used as the error message for any response other
				// than "0".
				var apiResponse = GetApiDailyPayrollAddResponse(dailyPayrollLine, company, userName, Utilities.ToUnencryptedString(password), drive, out responseStatus);
				if (apiResponse == "0")
				{
					// Add Success to acceptedTimeEntries list
					acceptedTimeEntries.Add(dailyPayrollLine.SCARecord);
				}
				else
				{
					// Add failure to rejectedTimeEntries list
					var error = new ErrorInformation(responseStatus, responseStatus);
					rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
				}

			}

			// Every input record ends up here: accepted, rejected by the API, or rejected in
			// validation, where it may appear once for each failed check.
			return new PostEntryResponse<TimeEntryV2>(errorInformation)
			{
				AcceptedPostings = acceptedTimeEntries,
				RejectedPostings = rejectedTimeEntries
			};
		}

		/// <summary>
		/// Creates daily payroll lines from the given time entries
		/// </summary>
		private static List<DailyPayrollLineV2> CreateDailyPayrollLines(IEnumerable<TimeEntryV2> timeEntries)
		{

			// Produces exactly one line per record, in input order. The pay type value is cast to
			// int, which truncates any fraction toward zero.
			var dailyPayrollLines = new List<DailyPayrollLineV2>();

			foreach (var timeEntry in timeEntries)
			{
				var payrollSummary = new StringBuilder();

				foreach (var note in timeEntry.Notes)
				{

					// Each note is followed by the three-character separator "\r\n\n", and the
					// last three characters are then cut off. So notes "A" and "B" give
					// "A\r\n\nB". With no notes the string stays empty and nothing is cut.
					payrollSummary.Append(note.Content + "\r\n\n");
				}

				var notes = payrollSummary.ToString();

				if (notes.Length > 0)
				{
					notes = notes.Substring(0, notes.Length - 3);
				}


				var dailyPayrollLine = new DailyPayrollLineV2(
					timeEntry,
					timeEntry.WorkDate,
					MBString.Str_Num_Val(timeEntry.EmployeeUniqueIdentifier),
					MBString.Str_Num_Val(timeEntry.JobUniqueIdentifier),
					MBString.Str_Num_Val(timeEntry.SubJobUniqueIdentifier),
					(int)MBString.Str_Num_Val(timeEntry.PayTypeUniqueIdentifier),
					MBString.Str_Num_Val(timeEntry.CostCodeUniqueIdentifier),
					timeEntry.Hours,
					notes);
				dailyPayrollLines.Add(dailyPayrollLine);
			}

			return dailyPayrollLines;
		}


		private static void PopulateMissingLineData(ref List<DailyPayrollLineV2> dailyPayrollLines)
		{
			// GetLocality fills these by ref. They are declared outside the loop, so each line
			// starts with whatever the previous line left in them. GetCertified and GetDepartment
			// then read isEmployeeCertified and departmentUniqueId.
			var isJobCertified = (decimal)0;
			var localityUniqueId = 0;
			var departmentUniqueId = (decimal)0;
			var isEmployeeCertified = false;
			var useHigherPayRate = MissingDataHandler.GetCompanyPayrollSettingUseHigherPayRate();
			var useEmployeePayrollLocality = MissingDataHandler.GetCompanyPayrollSettingEmployeeLocaleDefault();
			var isUnionized = false;
			

			foreach (var dailyPayrollLine in dailyPayrollLines)
			{
				// After pre-validation every line has hours, so this check only skips lines with
				// no employee number. Those lines are still posted, with default pay fields.
				if (dailyPayrollLine.Hours.HasValue && dailyPayrollLine.EmployeeNumber > 0)
				{
					if (dailyPayrollLine.SCARecord.Certified)
					{
						// Certified entries take their pay group straight from the certification
						// identifier, which validation has already checked against paygrp when it
						// is above zero.
						dailyPayrollLine.PayGroup = (int)MBString.Str_Num_Val(dailyPayrollLine.SCARecord.CertificationUniqueIdentifier);
					}
					else
					{
						dailyPayrollLine.PayGroup = MissingDataHandler.GetEmployeePayGroup(dailyPayrollLine.EmployeeNumber, dailyPayrollLine.PayType, dailyPayrollLine.Job);
					}
					dailyPayrollLine.Description = "Remote Time Entry";
					// GetLocality must run before GetCertified and GetDepartment because it fills
					// the ref values they read. In the same way, PayGroup is set before PayRate
					// and PayRate before CompCode, since each is an input to the next.
					dailyPayrollLine.Locality = MissingDataHandler.GetLocality(dailyPayrollLine.Job, dailyPayrollLine.EmployeeNumber, ref isJobCertified, ref localityUniqueId, ref departmentUniqueId, ref isEmployeeCertified, useEmployeePayrollLocality);
					dailyPayrollLine.Certified = MissingDataHandler.GetCertified(dailyPayrollLine.Job, dailyPayrollLine.EmployeeNumber, isEmployeeCertified);
					dailyPayrollLine.PayRate = MissingDataHandler.GetEmployeePayRate(dailyPayrollLine.EmployeeNumber, dailyPayrollLine.PayType, dailyPayrollLine.PayGroup, useHigherPayRate);
					dailyPayrollLine.CompCode = MissingDataHandler.GetEmployeeCompCode(dailyPayrollLine.EmployeeNumber, dailyPayrollLine.CostCode, dailyPayrollLine.PayType, dailyPayrollLine.PayGroup, dailyPayrollLine.PayRate);
					dailyPayrollLine.Department = MissingDataHandler.GetDepartment(dailyPayrollLine.EquipmentReparied, departmentUniqueId, dailyPayrollLine.CostCode, dailyPayrollLine.EmployeeNumber, dailyPayrollLine.Job);
				}
			}
		}


		private static List<DailyPayrollLineV2> PreValidateDailyPayrollLines(List<DailyPayrollLineV2> dailyPayrollLines, ref List<EntityErrorInformation<TimeEntryV2>> rejectedTimeEntries)
		{
			// Every check runs even after an earlier one fails, so one record can be added to
			// rejectedTimeEntries several times, once per failed check. isRejected only decides
			// whether the line is kept. A value of zero or less counts as absent, and its check is
			// skipped.
			var validLines = new List<DailyPayrollLineV2>();
			var isRejected = false;

			foreach (var dailyPayrollLine in dailyPayrollLines)
			{
				isRejected = false;

				if (dailyPayrollLine.Hours.HasValue)
				{
					
					//Validate employee exist in Sage 100C
					if (dailyPayrollLine.EmployeeNumber > 0)
					{
						if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "employ", dailyPayrollLine.EmployeeNumber.ToString(), "recnum") == 0)
						{
							var errorMessage = Strings.InvalidEmployee_Error + " " + dailyPayrollLine.EmployeeNumber.ToString() + " " +  Strings.GenericInvalidData_Error;
							var error = new ErrorInformation(errorMessage, errorMessage);
							rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
							isRejected = true;
						}
					}
					//Validate job exist and sub job exist in Sage 100C
					if (dailyPayrollLine.Job > 0)
					{
						if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "actrec", dailyPayrollLine.Job.ToString(), "recnum") == 0)
						{
							var errorMessage = Strings.InvalidJob_Error + " " + dailyPayrollLine.Job.ToString() + " " + Strings.GenericInvalidData_Error ;
							var error = new ErrorInformation(errorMessage, errorMessage);
							rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
							isRejected = true;
						}
						else if (dailyPayrollLine.Phase > 0)
						{
							var phase = dailyPayrollLine.Phase;
							// The key joins the phase and the job, each passed through Str_Pad_Str
							// with a space and 10. An empty phsnme result from jobphs rejects the
							// line.
							var lookupData = MBString.Str_Pad_Str(phase.ToString(), " ", 10) + MBString.Str_Pad_Str(dailyPayrollLine.Job.ToString(), " ", 10);
							var jobphsData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", lookupData, "phsidx");
							if (jobphsData.Length == 0)
							{
								var errorMessage = Strings.InvalidSubJob_Error + " " + dailyPayrollLine.Phase.ToString() + " " + Strings.GenericInvalidData_Error + " " + Strings.JobInfoOnSubJob_Error + " " + dailyPayrollLine.Job.ToString();
								var error = new ErrorInformation(errorMessage, errorMessage);
								rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
								isRejected = true;
							}
						}
					}
					else if (dailyPayrollLine.Phase > 0)
					{
						var error = new ErrorInformation(Strings.MissingJob_Error, Strings.MissingJob_Error);
						rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
						isRejected = true;
					}

					//Validate cost code exist in Sage 100C
					if (dailyPayrollLine.CostCode > 0)
					{
						if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "cstcde", dailyPayrollLine.CostCode.ToString(), "recnum") == 0)
						{
							var errorMessage = Strings.InvalidCostCode_Error + " " + dailyPayrollLine.CostCode.ToString() + " " + Strings.GenericInvalidData_Error;
							var error = new ErrorInformation(errorMessage, errorMessage);
							rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
							isRejected = true;
						}
					}

					//Validate paygroup exist in Sage 100C
					if (dailyPayrollLine.SCARecord.Certified)
					{
						var selectedPayGroup = MBString.Str_Num_Val(dailyPayrollLine.SCARecord.CertificationUniqueIdentifier);
						if (selectedPayGroup > 0)
						{
							if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "paygrp", selectedPayGroup.ToString(), "recnum") == 0)
							{
								var errorMessage = Strings.InvalidPaygroup_Error + " " + selectedPayGroup.ToString() + " " + Strings.GenericInvalidData_Error;
								var error = new ErrorInformation(errorMessage, errorMessage);
								rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
								isRejected = true;
							}
						}
					}

				}
				else
				{
					var error = new ErrorInformation(Strings.MissingHours_Error, Strings.MissingHours_Error);
					rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntryV2>(error, dailyPayrollLine.SCARecord));
					isRejected = true;
				}

				if (!isRejected)
				{
					validLines.Add(dailyPayrollLine);
				}
			}

			return validLines;
		}


		private static string GetApiDailyPayrollAddResponse(DailyPayrollLineV2 dailyPayrollLine, string company, string user, string password, string drive, out string statusMessage)
		{
			SmbXmlEntityAction smbXmlEntityAction;

			// Canada builds the request with DailyPayrollAddRq_Canada and every other edition uses
			// DailyPayrollAddRq. Both yield the SmbXmlEntityAction that is pushed.
			if (Utilities.GetProductEdition() == Utilities.ProductEdition.Canada)
			{
				DailyPayrollAddRq_Canada dailyPayrollAddRq = new DailyPayrollAddRq_Canada();
				smbXmlEntityAction = dailyPayrollAddRq.PopulateData(dailyPayrollLine);
			}
			else
			{
				DailyPayrollAddRq dailyPayrollAddRq = new DailyPayrollAddRq();
				smbXmlEntityAction = dailyPayrollAddRq.PopulateData(dailyPayrollLine);
			}
			// Call Api
			statusMessage = string.Empty;
			// Returns the PushToApi response unchanged; PostTimeEntry treats "0" as success.
			var apiResponseMessage = ApiManager.PushToApi(drive, smbXmlEntityAction, company, user, password, out statusMessage);

			return apiResponseMessage;
		}
	}
}
