/*
 * Implements IEntityPosting with only time entries supported; the equipment cost and production
 * unit entry points throw NotSupportedException for any input. PostTimeEntry initializes the
 * plugin, gets a data path from the connection information, checks credentials against it, then
 * hands the entries to TimeEntryManager.PostTimeEntry. Every return from it calls
 * DeInitializePlugin once.
 */
using System.Collections.Generic;
using System.Security;
using PelraRo.CloudConnector.Integration.Interfaces;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Shared;

namespace NorveTor.ScaPlugin
{
    public class EntityPosting : IEntityPosting
    {
        public PostEntryResponse<EquipmentCost> PostEquipmentCostEntry(string userName, SecureString password, string connectionInformation, IEnumerable<EquipmentCost> equipmentCosts)
        {
            throw new System.NotSupportedException();
        }

        public PostEntryResponse<ProductionUnit> PostProductionUnitEntry(string userName, SecureString password, string connectionInformation, IEnumerable<ProductionUnit> productionUnits)
        {
            throw new System.NotSupportedException();
        }

        public PostEntryResponse<TimeEntry> PostTimeEntry(string userName, SecureString password, string connectionInformation, IEnumerable<TimeEntry> timeEntries)
        {
            Initialization.InitializePlugin();

            var warnings = new List<string>();
            var errors = new List<ErrorInformation>();
            System.TimeSpan? retry;

            var dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInformation);

            // A null or empty data path skips validation and posting and falls through to the
            // mapping error below.
            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref warnings, ref errors, out retry))
                {
                    Initialization.DeInitializePlugin();
                    return new PostEntryResponse<TimeEntry>(errors, retry, warnings);
                }

                try
                {
                    return Time_Entry.TimeEntryManager.PostTimeEntry(userName, password, dataPath, timeEntries);
                }
                catch (System.Exception ex)
                {
                    var sCallerMethodName = string.Empty;
                    Utilities.FormatExceptionText(ex, sCallerMethodName, ref errors);

                    // Any exception from posting becomes error entries with a five-minute retry;
                    // the finally block still deinitializes the plugin.
                    return new PostEntryResponse<TimeEntry>(errors, new System.TimeSpan(0, 5, 0), warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }

            // Both texts are the mapping error followed by the raw connection information, and
            // retry is null here.
            errors.Add(new ErrorInformation(Internal.Strings.UNCMapping_Error + ": " + connectionInformation, Internal.Strings.UNCMapping_Error + ": " + connectionInformation));

            Initialization.DeInitializePlugin();

            return new PostEntryResponse<TimeEntry>(errors, null, warnings);
        }
    }
}
