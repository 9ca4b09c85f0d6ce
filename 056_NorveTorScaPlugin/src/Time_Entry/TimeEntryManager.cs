/*
 * Posts a batch of time entries to the back office as daily payroll lines and sorts them into
 * accepted and rejected postings. Entries are turned into payroll lines, checked against the
 * company data files, given derived payroll fields, and then sent one at a time through
 * ApiManager, whose data drive is set from the first character of the data path. The data path
 * must be set in DataFunctions before validation, because the record lookups read it back from
 * there. A line that fails any pre-check never reaches the API. A line that does reach it is
 * accepted only when the returned status code is "0".
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Shared;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
using ZalriRix.StringUtilities;
using ZalriRix.DB;

namespace NorveTor.ScaPlugin.Time_Entry
{
    internal class TimeEntryManager
    {
        #region Public Methods
        /// <summary>
        /// Accepted entries come back as their original TimeEntry objects and rejected ones are
        /// paired with an error. An entry rejected during pre-validation can appear several times
        /// in the rejected list, once for each check it failed.
        /// </summary>
        public static PostEntryResponse<TimeEntry> PostTimeEntry(string userName, SecureString password, string dataPath, IEnumerable<TimeEntry> timeEntries)
        {
            List<TimeEntry> approvedTimeEntries = new List<TimeEntry>();
            List<EntityErrorInformation<TimeEntry>> rejectedTimeEntries = new List<EntityErrorInformation<TimeEntry>>();

            DataFunctions.SetDataPath(dataPath);

            List<DailyPayrollLine> dailyPayrollLines = CreateDailyPayrollLines(timeEntries);
            // Only the lines that passed come back. Errors for the rest are appended to
            // rejectedTimeEntries, and API failures later join the same list.
            dailyPayrollLines = PreValidateDailyPayrollLines(dailyPayrollLines, ref rejectedTimeEntries);

            // Derived fields are filled only for lines that survived validation, so these lookups
            // never run for unknown employees or jobs.
            PopulateMissingLineData(ref dailyPayrollLines);

            // The first character of the path is used as the drive, so a path like
            // "F:\Data\Company" gives "F".
            string unc = dataPath.Substring(0, 1);
            string company = MBString.GetCompanyNameFromPath(dataPath);
            //Bypass Vertical checks as they can cause hangs and timeouts
            ApiManager.DisableRequests();
            ApiManager.SetDataDrive(unc);
            ApiManager.EnableRequests();

            List<string> messages = new List<string>();
            string statusMessage;
            // This is the status code the API returns for a successful add. Any other value,
            // including an empty one, marks the line as rejected.
            const string statusCode = "0";

            foreach (DailyPayrollLine dailyPayrollLine in dailyPayrollLines)
            {
                statusMessage = string.Empty;
                // The password is converted to plain text for each call, because the push takes it
                // as a string.
                string _strStatusCode = GetApiDailyPayrollAddResponse(dailyPayrollLine, company, userName, Utilities.ToUnencryptedString(password), unc, out statusMessage);

                if (_strStatusCode == statusCode)
                    approvedTimeEntries.Add(dailyPayrollLine.SCARecord);
                else
                {
                    // The API's status message is used as both texts of the error.
                    ErrorInformation errorInformation = new ErrorInformation(statusMessage, statusMessage);
                    rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(errorInformation, dailyPayrollLine.SCARecord));
                }
            }

            return new PostEntryResponse<TimeEntry>(messages)
                       {
                           AcceptedPostings = approvedTimeEntries,
                           RejectedPostings = rejectedTimeEntries
                       };
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds one payroll line per entry, in input order, and keeps the source TimeEntry on the
        /// line so results can be reported against it. Each note is followed by "\r\n\n", and the
        /// final three-character separator is cut off, so notes "a" and "b" become "a\r\n\nb". The
        /// pay type value is cast to Int32, which drops any fraction.
        /// </summary>
        private static List<DailyPayrollLine> CreateDailyPayrollLines(IEnumerable<TimeEntry> timeEntries)
        {
            List<DailyPayrollLine> dailyPayrollLines = new List<DailyPayrollLine>();

            foreach (TimeEntry timeEntry in timeEntries)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var note in timeEntry.Notes)
                    sb.Append(note.Content + "\r\n\n");

                string description = sb.ToString();
                // Any non-empty result ends in the three-character separator, so the cut stays in
                // range. With no notes the description stays empty.
                if (description.Length > 0)
                    description = description.Substring(0, description.Length - 3);

                DailyPayrollLine dpLine = new DailyPayrollLine(timeEntry, timeEntry.WorkDate, MBString.Str_Num_Val(timeEntry.EmployeeUniqueIdentifier), MBString.Str_Num_Val(timeEntry.JobUniqueIdentifier), MBString.Str_Num_Val(timeEntry.SubJobUniqueIdentifier), (Int32)MBString.Str_Num_Val(timeEntry.PayTypeUniqueIdentifier), MBString.Str_Num_Val(timeEntry.CostCodeUniqueIdentifier), timeEntry.Hours, description);

                dailyPayrollLines.Add(dpLine);
            }

            return dailyPayrollLines;
        }

        /// <summary>
        /// Fills derived fields only for lines that have hours and an employee number above zero.
        /// The call order matters. GetLocality writes the tax percentage, class and group record
        /// numbers and the certified flag through ref; GetCertified then uses that flag, and
        /// GetDepartment uses the group number. Pay group feeds pay rate, and both feed comp code.
        /// The ref variables live outside the loop, so each line's lookup starts from the values
        /// left by the previous line.
        /// </summary>
        private static void PopulateMissingLineData(ref List<DailyPayrollLine> dailyPayrollLines)
        {
            decimal dStateTaxPercentage = 0;
            int iClassRecNum = 0;
            decimal dGroupRecNum = 0;

            // Company-wide settings are read once and applied to every line.
            bool bHigherPayrate = MissingDataHandler.GetCompanyPayrollSettingUseHigherPayRate();
            bool bLocaleDefault = MissingDataHandler.GetCompanyPayrollSettingEmployeeLocaleDefault();
            bool bCertified = false;

            foreach (DailyPayrollLine payrollLine in dailyPayrollLines)
            {
                if (payrollLine.Hours.HasValue && payrollLine.EmployeeNumber > 0)
                {
                    // This replaces the note-based description with fixed text on every line that
                    // gets derived data.
                    payrollLine.Description = "Remote Time Entry";
                    payrollLine.Locality = MissingDataHandler.GetLocality(payrollLine.Job, payrollLine.EmployeeNumber, ref dStateTaxPercentage, ref iClassRecNum, ref dGroupRecNum, ref bCertified, bLocaleDefault);
                    payrollLine.Certified = MissingDataHandler.GetCertified(payrollLine.Job, payrollLine.EmployeeNumber, bCertified);
                    payrollLine.PayGroup = MissingDataHandler.GetEmployeePayGroup(payrollLine.EmployeeNumber, payrollLine.PayType, payrollLine.Job);
                    payrollLine.PayRate = MissingDataHandler.GetEmployeePayRate(payrollLine.EmployeeNumber, payrollLine.PayType, payrollLine.PayGroup, bHigherPayrate);                                        
                    payrollLine.CompCode = MissingDataHandler.GetEmployeeCompCode(payrollLine.EmployeeNumber, payrollLine.CostCode, payrollLine.PayType, payrollLine.PayGroup, payrollLine.PayRate);
                    payrollLine.Department = MissingDataHandler.GetDepartment(payrollLine.EquipmentReparied, dGroupRecNum, payrollLine.CostCode, payrollLine.EmployeeNumber, payrollLine.Job);
                }                
            }
        }

        /// <summary>
        /// Returns the lines that pass every check, in order. Each failed check adds its own error.
        /// A line without hours gets only the missing-hours error and no further checks. Employee,
        /// job and cost code are checked only when above zero, so a zero value passes. A phase is
        /// looked up only when its job exists; a phase with a job of zero or less is rejected as a
        /// missing job.
        /// </summary>
        private static List<DailyPayrollLine> PreValidateDailyPayrollLines(List<DailyPayrollLine> dailyPayrollLines, ref List<EntityErrorInformation<TimeEntry>> rejectedTimeEntries)
        {
            List<DailyPayrollLine> approvedPayrollLines = new List<DailyPayrollLine>();

            foreach (DailyPayrollLine dpLine in dailyPayrollLines)
            {
                bool bReject = false;

                //Check if provided values match existing back office data (ex. employee exists in Employ file)
                if (dpLine.Hours.HasValue)
                {
                    // When Dbs_Rcd_Ext returns 0 for the recnum lookup in the employ file, the
                    // employee is treated as not existing.
                    if (dpLine.EmployeeNumber > 0)
                    {
                        //Checking "employ\_key" by combining "recnum" and employee number seems not to work
                        if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "employ", dpLine.EmployeeNumber.ToString(), "recnum") == 0)
                        {
                            string statusMessage = Strings.InvalidEmployee_Error + " " + dpLine.EmployeeNumber.ToString() + " " + Strings.GenericInvalidData_Error;
                            ErrorInformation _objErrorInformation = new ErrorInformation(statusMessage, statusMessage);
                            rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                            bReject = true;
                        }
                    }

                    if (dpLine.Job > 0)
                    {
                        //Checking "actrec\_key" by combining "recnum" and employee number seems not to work
                        if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "actrec", dpLine.Job.ToString(), "recnum") == 0)
                        {
                            string statusMessage = Strings.InvalidJob_Error + " " + dpLine.Job.ToString() + " " + Strings.GenericInvalidData_Error;
                            ErrorInformation _objErrorInformation = new ErrorInformation(statusMessage, statusMessage);
                            rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                            bReject = true;                            
                        }
                        else if (dpLine.Phase > 0)
                        {
                            string key;
                            string phase;
                            decimal Phase = dpLine.Phase;
                            // The jobphs key is the phase followed by the job, each passed through
                            // Str_Pad_Str with a space and width 10, and read by the phsidx index.
                            // An empty phsnme result means the phase is not found for that job.
                            key = MBString.Str_Pad_Str(Phase.ToString(), " ", 10) + MBString.Str_Pad_Str(dpLine.Job.ToString(), " ", 10);
                            phase = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", key, "phsidx");

                            if (phase.Length == 0)
                            {
                                string statusMessage = Strings.InvalidSubJob_Error + " " + dpLine.Phase.ToString() + " " + Strings.GenericInvalidData_Error + " " + Strings.JobInfoOnSubJob_Error + " " + dpLine.Job.ToString();
                                ErrorInformation _objErrorInformation = new ErrorInformation(statusMessage, statusMessage);
                                rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                                bReject = true;      
                            }
                        }
                    }
                    else if (dpLine.Phase > 0)
                    {
                        // A phase with no job is an error of its own, separate from the job
                        // checks.
                        ErrorInformation _objErrorInformation = new ErrorInformation(Strings.MissingJob_Error, Strings.MissingJob_Error);
                        rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                        bReject = true;  
                    }

                    if (dpLine.CostCode > 0)
                    {
                        //Checking "cstcde\_key" by combining "recnum" and employee number seems not to work
                        if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "cstcde", dpLine.CostCode.ToString(), "recnum") == 0)
                        {
                            string statusMessage = Strings.InvalidCostCode_Error + " " + dpLine.CostCode.ToString() + " " + Strings.GenericInvalidData_Error;
                            ErrorInformation _objErrorInformation = new ErrorInformation(statusMessage, statusMessage);
                            rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                            bReject = true;
                        }
                    }
                }
                else
                {
                    ErrorInformation _objErrorInformation = new ErrorInformation(Strings.MissingHours_Error, Strings.MissingHours_Error);
                    rejectedTimeEntries.Add(new EntityErrorInformation<TimeEntry>(_objErrorInformation, dpLine.SCARecord));
                    bReject = true;
                }

                // Lines with any error are dropped here, so later steps see only fully valid
                // lines.
                if (!bReject)
                    approvedPayrollLines.Add(dpLine);
            }

            return approvedPayrollLines;
        }

        /// <summary>
        /// Builds the add request for the current edition from the line and pushes it to the API on
        /// the given drive. It returns the API's status code and puts the message in statusMessage.
        /// The Canada edition uses DailyPayrollAddRq_Canada; every other edition uses
        /// DailyPayrollAddRq.
        /// </summary>
        private static string GetApiDailyPayrollAddResponse(DailyPayrollLine dailyPayrollLine, string company, string user, string password, string drive, out string statusMessage)
        {
            SmbXmlEntityAction _objSMBXMLAction = null;
            if (Utilities.GetProductEdition() == Utilities.ProductEdition.Canada)
            {
                DailyPayrollAddRq_Canada _objDailyPayrollAddRq = new DailyPayrollAddRq_Canada();
                _objSMBXMLAction = _objDailyPayrollAddRq.PopulateData(dailyPayrollLine);
            }
            else
            {
                DailyPayrollAddRq _objDailyPayrollAddRq = new DailyPayrollAddRq();
                _objSMBXMLAction = _objDailyPayrollAddRq.PopulateData(dailyPayrollLine);
            }

            statusMessage = string.Empty;
            return ApiManager.PushToApi(drive, _objSMBXMLAction, company, user, password, out statusMessage);
        }                

        #endregion
    }
}
