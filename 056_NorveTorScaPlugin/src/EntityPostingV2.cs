/*
 * Implements IEntityPostingV2 with the same flow as the first time entry poster, for TimeEntryV2
 * through TimeEntryManagerV2.PostTimeEntry: initialize, resolve the data path, validate
 * credentials, post, and deinitialize once on every return.
 */
using System;
using System.Collections.Generic;
using System.Security;
using PelraRo.CloudConnector.Integration.Interfaces;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Shared;
using NorveTor.ScaPlugin.Time_Entry;

namespace NorveTor.ScaPlugin
{
    public class EntityPostingV2 : IEntityPostingV2
    {
        public PostEntryResponse<TimeEntryV2> PostTimeEntryV2(string userName, SecureString password, string connectionInformation, IEnumerable<TimeEntryV2> timeEntries)
        {
            Initialization.InitializePlugin();

            var warnings = new List<string>();
            var errors = new List<ErrorInformation>();
            TimeSpan? retry;

            var dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInformation);

            if (!String.IsNullOrEmpty(dataPath))
            {
                // On failed validation the warnings, errors and retry that the check filled in are
                // returned as they are.
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref warnings, ref errors, out retry))
                {
                    Initialization.DeInitializePlugin();
                    return new PostEntryResponse<TimeEntryV2>(errors, retry, warnings);
                }

                try
                {
                    return TimeEntryManagerV2.PostTimeEntry(userName, password, dataPath, timeEntries);
                }
                catch (Exception ex)
                {
                    var sCallerMethodName = String.Empty;
                    Utilities.FormatExceptionText(ex, sCallerMethodName, ref errors);

                    // Exceptions become errors with a five-minute retry interval, while finally
                    // still runs DeInitializePlugin.
                    return new PostEntryResponse<TimeEntryV2>(errors, new TimeSpan(0, 5, 0), warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }

            // string.Format yields the same mapping error and connection information text as the
            // concatenation in EntityPosting; retry is null for this case.
            errors.Add(new ErrorInformation(string.Format("{0}: {1}", Internal.Strings.UNCMapping_Error, connectionInformation), string.Format("{0}: {1}", Internal.Strings.UNCMapping_Error, connectionInformation)));

            Initialization.DeInitializePlugin();

            return new PostEntryResponse<TimeEntryV2>(errors, null, warnings);
        }
    }
}
